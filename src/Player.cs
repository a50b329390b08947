/*
 * Physics-driven player character controlled from Update. Each frame it fires on F, applies
 * horizontal input, clamps horizontal speed and then tries a jump. A downward linecast from
 * groundCheck against groundLayer decides whether horizontal force and jumps are allowed.
 * horizontalDirection comes from the Horizontal axis, and face keeps its last nonzero sign so
 * shots still have a direction while standing still.
 */
using UnityEngine;

// 角色控制器
public class Player : MonoBehaviour
{
    public GameObject jumpSound;//跳躍音效

    public int score = 0;//數量

    // 物件與組建
    Rigidbody2D playerRigidbody2D;

    // 屬性   
    [Header("子彈射點")]
    public GameObject ShootPoint;
    public GameObject Bullet;//子彈

    [Header("目前的水平速度")]
    public float speedX;          // 角色的水平速度

    [Header("目前的水平方向")]
    public float horizontalDirection; // 角色的水平方向

    const string HORIZONTAL = "Horizontal";

    [Header("水平推力")]
    [Range(0f, 150f)]
    public float xForce;              // 角色水平移動的力量

    float speedY;           // 角色垂直速度

    [Header("最大水平速度")]
    public float maxSpeedX;           // 角色水平移動的最大速度


    [Header("垂直向上推力")]
    public float yForce;              // 角色垂直移動的力量

    [Header("感應地板的距離")]
    [Range(0f, 0.5f)]
    public float distance;    // 感應地板的距離

    [Header("偵測地板的射線起點")]
    public Transform groundCheck;     // 偵測地板的射線起點

    [Header("地面圖層")]
    public LayerMask groundLayer;

    public bool grounded;             // 是否在地板上

    public  int face = 1;

public void Shoot()//子彈算砲彈方向的
{
    // The bullet is created as a child of ShootPoint, so it starts at that point's position.
    GameObject bullet =Instantiate(Bullet, ShootPoint.transform);

    if(horizontalDirection > 0)
    {
        face = 1;
    }
     else if(horizontalDirection <0)
    {
        face =-1;
    }
    // Along x only, for example face -1 pushes with force -1000. The bullet is removed after 3
    // seconds.
    bullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(face*1000,0));//加上初速
    
    Destroy(bullet,3);
}

    // 控制水平速度
    public void ControlSpeed()
    {
        speedX = playerRigidbody2D.velocity.x;
        speedY = playerRigidbody2D.velocity.y;

        // With maxSpeedX 5, an x velocity of 7.2 becomes 5 and -8 becomes -5, while vertical
        // velocity is kept.
        float value = Mathf.Clamp(speedX, -maxSpeedX, maxSpeedX);
        playerRigidbody2D.velocity = new Vector2(value, speedY);
    }


    /// <summary>
    /// GetKeyDown is true only on the frame Space is pressed, so holding it does not jump again.
    /// </summary>
    public bool JumpKey { get { return Input.GetKeyDown(KeyCode.Space);} }


    // =====================================================

    // 嘗試跳躍
    void TryJump()
    {
        if (IsGround && JumpKey)
        {
           playerRigidbody2D.AddForce(Vector2.up * yForce);//上升

            GameObject sound = Instantiate(jumpSound);//音效
            Destroy(sound, 1);
        }
    }

    // 偵測是否在地上
    bool IsGround
    {
        get
        {
            Vector2 start = groundCheck.position;
            // The ray ends distance below the start, for example start y 1.0 and distance 0.2 give
            // end y 0.8.
            Vector2 end = new Vector2(start.x, start.y - distance);

            // Unity編輯器顯示
            Debug.DrawLine(start, end, Color.blue);

            // 射線
            grounded = Physics2D.Linecast(start, end, groundLayer);
            return grounded;
        }
    }

    // =====================================================

    void Start()
    {
        // Must be set here before Update uses the body.
        playerRigidbody2D = GetComponent<Rigidbody2D>();
    }

    void MovementX()//水平方向
    {
        if (IsGround)
        {
            horizontalDirection = Input.GetAxis(HORIZONTAL);

            // With no input on the ground the horizontal velocity is set to 0, stopping the player
            // dead, since the expression multiplies by zero; vertical velocity is kept.
            if (horizontalDirection == 0)
                playerRigidbody2D.velocity = new Vector2(xForce * (horizontalDirection * 0.5f), playerRigidbody2D.velocity.y);
            else
                playerRigidbody2D.AddForce(new Vector2(xForce * horizontalDirection, 0));
        }
        else
        {
            horizontalDirection = Input.GetAxis(HORIZONTAL);
            // In the air, input only updates horizontalDirection for shooting, and velocity is
            // reassigned unchanged, so air momentum is kept.
            playerRigidbody2D.velocity = new Vector2(playerRigidbody2D.velocity.x, playerRigidbody2D.velocity.y);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.F))//按F子彈
        {
            // Shoot runs before MovementX, so it uses the direction read on the previous frame.
            Shoot();
        }
        
        MovementX();
        ControlSpeed();
        TryJump();
    }
}
